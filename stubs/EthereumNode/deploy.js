// Compiles LogRegistry.sol with solc and deploys it from the node's first account to the node at the address given
// (default: the one `npm start` runs); prints the contract's address.
const fs = require('fs');
const path = require('path');
const solc = require('solc');

const rpcUrl = process.argv[2] || 'http://127.0.0.1:18040';

async function rpc(method, params) {
  const response = await fetch(rpcUrl, {
    method: 'POST',
    headers: { 'content-type': 'application/json' },
    body: JSON.stringify({ jsonrpc: '2.0', id: 1, method, params }),
  });
  const answer = await response.json();
  if (answer.error) throw new Error(answer.error.message);
  return answer.result;
}

async function main() {
  const input = {
    language: 'Solidity',
    sources: { 'LogRegistry.sol': { content: fs.readFileSync(path.join(__dirname, 'LogRegistry.sol'), 'utf8') } },
    // ganache 7.9 runs the Shanghai rules; newer solc would emit Cancun opcodes by default.
    settings: { evmVersion: 'shanghai', outputSelection: { '*': { '*': ['evm.bytecode.object'] } } },
  };
  const output = JSON.parse(solc.compile(JSON.stringify(input)));
  const errors = (output.errors || []).filter((e) => e.severity === 'error');
  if (errors.length) throw new Error(errors.map((e) => e.formattedMessage).join('\n'));
  const bytecode = '0x' + output.contracts['LogRegistry.sol'].LogRegistry.evm.bytecode.object;

  const [from] = await rpc('eth_accounts', []);
  const txHash = await rpc('eth_sendTransaction', [{ from, data: bytecode, gas: '0x3d0900' }]);
  let receipt;
  while (!(receipt = await rpc('eth_getTransactionReceipt', [txHash]))) await new Promise((r) => setTimeout(r, 200));
  if (receipt.status !== '0x1') throw new Error('the deployment failed: ' + txHash);
  console.log(receipt.contractAddress);
}

main().catch((e) => {
  console.error(e.message);
  process.exit(1);
});
